<title>公司网站</title>
<meta name="keywords"    content="公司,产品" >
<meta name="description"  content="公司网站" >
