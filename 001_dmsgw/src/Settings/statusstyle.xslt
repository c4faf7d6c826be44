<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/StatusInfo">
    <html>
      <head>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
        <meta http-equiv="refresh" content="60" />
        <title>アップロード状態</title>
      </head>
      <body>
        <table border="1">
          <tr><th>接続先</th><td><xsl:value-of select="ConnectName" /></td></tr>
          <tr><th>アップロード時間帯</th><td><xsl:value-of select="TimeZone" /></td></tr>
          <tr><th>状態</th><td><xsl:value-of select="Status" /></td></tr>
          <tr><th>最終アップロード日時</th><td><xsl:value-of select="UploadLastTime" /></td></tr>
          <tr><th>アップロード待ち件数</th><td><xsl:value-of select="UploadWaitCount" /></td></tr>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
